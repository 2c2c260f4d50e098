-- The shop's tables and the few rows that the jobs need; db.sh loads it afresh.
SET client_min_messages = warning;
DROP SCHEMA IF EXISTS public CASCADE;
CREATE SCHEMA public;
CREATE TABLE product (product_id bigint PRIMARY KEY, name text, description text, price numeric(10,2), category_id int,
  parent_product_id bigint REFERENCES product, featured boolean, review_count int, average_rating numeric);
CREATE TABLE customer (master_customer_id text PRIMARY KEY, first_name text, last_name text, email text);
CREATE TABLE wish_list (customer_id text, product_id bigint REFERENCES product, PRIMARY KEY (customer_id, product_id));
CREATE TABLE recently_viewed (customer_id text, product_id bigint REFERENCES product, viewed_on timestamp,
  PRIMARY KEY (customer_id, product_id));
CREATE TABLE review (product_star_rating_id bigserial PRIMARY KEY, product_id bigint REFERENCES product,
  customer_id text, comments text, star_rating smallint, created_on timestamp DEFAULT clock_timestamp(), flagged_by text);
CREATE TABLE country (code text PRIMARY KEY, name text, tax_rate numeric);
CREATE TABLE ship_via (code text PRIMARY KEY, description text, cost numeric(10,2), free_shipping boolean, org_id text,
  org_unit_id text, country_code text REFERENCES country);
CREATE TABLE address (address_id serial PRIMARY KEY, master_customer_id text, address1 text, city text,
  postal_code text, country_code text REFERENCES country);
CREATE TABLE credit_card (credit_card_id serial PRIMARY KEY, master_customer_id text, card_number text, expiry text);
CREATE TABLE cart (cart_item_id bigserial PRIMARY KEY, customer_id text, is_anonymous boolean,
  product_id bigint REFERENCES product, quantity int, ship_via_code text REFERENCES ship_via,
  UNIQUE (customer_id, is_anonymous, product_id));
CREATE TABLE orders (order_number serial PRIMARY KEY, master_customer_id text, address_id int REFERENCES address,
  credit_card_id int NOT NULL REFERENCES credit_card, sub_total numeric, shipping numeric, tax numeric, total numeric);
CREATE TABLE order_line (order_number int REFERENCES orders, product_id bigint REFERENCES product, quantity int,
  price numeric, ship_via_code text);

INSERT INTO product VALUES (1, 'Garden Tool Set', 'Spade and rake', 35, 1, NULL, false, 0, 0),
  (2, 'Spade', 'Steel spade', 20, 1, 1, false, 0, 0), (3, 'Rake', 'Wide rake', 15, 1, 1, false, 0, 0),
  (4, 'Watering Can', 'Ten litre can', 12.50, 1, NULL, true, 0, 0), (5, 'Sun Hat', 'Wide brim hat', 18, 2, NULL, false, 0, 0);
INSERT INTO customer VALUES ('C1001', 'Ada', 'Lovelace', 'ada@example.com');
INSERT INTO country VALUES ('US', 'United States', 0.07), ('CA', 'Canada', 0.13);
INSERT INTO ship_via VALUES ('UPS', 'UPS Ground', 5, false, 'SHOP', 'WEB', 'US'), ('AIR', 'Air Express', 15, false, 'SHOP', 'WEB', 'US'),
  ('FREE', 'Free Ground', 0, true, 'SHOP', 'WEB', 'US'), ('CPC', 'Canada Post', 9, false, 'SHOP', 'WEB', 'CA');
